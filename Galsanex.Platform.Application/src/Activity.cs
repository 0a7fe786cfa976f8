/*
 * Defines the volunteer activity record, whose attributes set its key, new-record defaults,
 * required fields, picklists and lookup titles, together with the App logic class that searches,
 * creates, links and deletes activities through the shared CRUD base. Queries run through
 * search_query and Apply on a fresh PlatformDataContext that each method disposes, and the filter
 * helpers add a ColumnFilter to a QueryModifier before calling Search. Writes that touch several
 * records run inside a read-committed transaction, which is completed only when the accumulated
 * ValidationResultCollection reports success. Full adds joined titles and computed signup figures,
 * Composite pairs a target activity with a parent-linked copy, CascadingDelete refuses deletion
 * while signups exist and removes time slots once confirmed, and ActivityPickList lists activities
 * by title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using System.Runtime.CompilerServices;
using System.Transactions;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
    [GenerateOrder(new string[] { "ActivityID", "Title", "Description", "Instructions", "ActivityTemplateID", "ActivityTypeID", "SupervisorPersonID", "DefaultBlockSizeMinutes", "ParentID", "ParentSystemClassID" })]
    [Activity.CascadingDelete]
    public partial class Activity : GalsanexPlatformObject<Activity, tw_Activity>, IFilterable
    {
        #region Properties

        // Primary key; new records receive a fresh Guid, and the field is hidden and disabled so
        // forms never edit it.
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Activity")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ActivityID { get; set; }

        // Required category. The ForeignKey names ActivityTypeTitle, which is the joined display
        // title that Full exposes for this ID.
        [PicklistField(PicklistName = typeof(ActivityType.ActivityTypePickList), Mode = PicklistMode.AutoComplete)]
        [ForeignKey(typeof(ActivityType), "Title", "ActivityTypeTitle", "Activity Category")]
        [IsRequired]
        [NiceName("Activity Category", "Activity categories help you group and organize your volunteer activities. For example, you can have activity categories titled \"Fundraising\" and \"Maintenance\". Within those categories, you can have various activities such as \"Tuesday Phone Bank\" under the Fundraising category and \"Paint Board Room\" and \"Install New Windows\" under the Maintenance category. Categories can be used when running reports and they also permit volunteers to filter opportunities by activity categories in the portal.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ActivityTypeID { get; set; }

        [PicklistField(PicklistName = typeof(ActivityTemplate.ActivityTemplatePickList), Mode = PicklistMode.AutoComplete)]
        [ForeignKey(typeof(ActivityTemplate), "Title", "ActivityTemplateTitle", "Activity Template")]
        [NiceName("Activity Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? ActivityTemplateID { get; set; }

        // ParentID carries no foreign key of its own. Together with ParentSystemClassID it
        // identifies the owning item, whatever its type, and GetByParentID, AddTo,
        // DeleteByParentID and the composite methods all filter on it.
        [NiceName("Item Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? ParentID { get; set; }

        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [NiceName("Item Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int? ParentSystemClassID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }

        [NiceName("Description", "This field is optional, but we highly recommend you use it. Activity descriptions appear in the volunteer portal.<br /><br />Example:<br />We need volunteers to come in on March 4 to install the windows in the main office.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(1000)]
        [Searchable]
        [NewValue("")]
        [IsTextArea]
        public string Description { get; set; }

        [NiceName("Instructions", "This field is optional, but we highly recommend you use it. Instructions help volunteers know exactly what is required of them when they volunteer for this activity. These instructions appear in the volunteer portal.<br /><br />Tip: It's often helpful to lay out instructions as a series of steps such as:<br />1) Stop by the main office to pick up the room keys the day before your volunteer activity.<br />2) Arrive at school at 7am on the day of your volunteer activity<br />3) Use the keys to get access to the supplies from Room 101<br />4) When you are done with the activity, put supplies back in Room 101<br />5) Notify the staff that you have dropped the keys off in the main office mailbox")]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        [Searchable]
        [NewValue("")]
        public string Instructions { get; set; }

        // Chosen through a finder with type-ahead off and creation of new people disallowed. Its
        // display text comes from SupervisorPersonTitle, because the ForeignKey names no title
        // column.
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.Finder, JITDisplayPropertyName = "SupervisorPersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        [ForeignKey(typeof(Person), null, "SupervisorPersonTitle", "Supervisor Person")]
        [NiceName("Supervisor Person", "This field is optional and mainly for record keeping. This field allows you to designate a supervisor for this activity. Any person from your person table can be designated as the supervisor.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? SupervisorPersonID { get; set; }

        [PicklistField(PicklistName = typeof(VolunteerEvent.VolunteerEventPickList), Mode = PicklistMode.AutoComplete)]
        [ForeignKey(typeof(VolunteerEvent), "Title", "VolunteerEventTitle", "Volunteer Event")]
        [NiceName("Volunteer Event")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? VolunteerEventID { get; set; }

        // New records start at 60 minutes. GetNew also sets 60 itself and lets a template
        // overwrite that value.
        [NiceName("Default Block Size (In Minutes)", "This is the default length of time in minutes for each block of time for this activity. A block is the minimum amount of time that each volunteer must commit to the activity. Volunteers can sign up for multiple blocks if they want to volunteer more time. Don't worry if you don't know the precise length of time for the blocks yet, you can always edit this value later.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(60)]
        public int DefaultBlockSizeMinutes { get; set; }

        // Set to the current time on new records and disabled in forms. Modified has the same
        // settings.
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        #region Constructors

        public Activity()
        {
        }

        public Activity(tw_Activity obj) : base(obj)
        {
        }

        #endregion

        #region Base Methods

        // Returns a new context on every call, with CommandTimeout set to 36000 seconds (ten
        // hours). The caller owns that context and must dispose it.
        public override System.Data.Linq.DataContext GetDataContext()
        {
            var ctx = new PlatformDataContext(GetConnectionString());
            ctx.CommandTimeout = 36000;
            return ctx;
        }

		// Creates a throwaway Activity only to reach the instance GetDataContext. Each read yields
		// a separate context, so callers wrap it in using.
		static protected PlatformDataContext NewDataContext
		{
			get
			{
				return new Activity().GetDataContext() as PlatformDataContext;
			}
		}

        public override Type GetEditorViewType()
        {
                        return typeof(ActivityView);
        }

		// Treats the given Guid as the FilterID on an empty modifier, then counts the rows that
		// Apply returns for that filtered query.
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			var mod = new Common.Lib.QueryModifier();
			mod.FilterID = FilterIDOrFilterConditionID;

			using (var ctx = NewDataContext)
			{
				var sb = App.search_query(ctx, mod);
				return sb.Apply(ctx, mod).Count();
			}
		}

	public override int GetSystemClassId()
	    {
	        return 1600;
	    }

	    public override string SecurableName
	    {
	        get  { return "Activity"; }
	    }

        #endregion

		public partial class App : GalsanexCrudApplicationLogic<Activity, tw_Activity, Full, Guid, App>
		{

			#region ActivityTemplateID Methods

			/// <summary>
			/// A null modifier is replaced with a new one. A modifier supplied by the caller is
			/// mutated, since the column filter is added to it, so reusing one modifier across
			/// calls stacks the filters. The other GetBy methods follow the same pattern.
			/// </summary>
			public static PagedResult<Full> GetByActivityTemplateID(Guid ActivityTemplateID, QueryModifier modifier = null)
			{
                modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ActivityTemplateID", "System.Guid", ActivityTemplateID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// The value reaches the new record through the parameter dictionary passed to the base
			/// New. The other NewWith methods work the same way for their own fields.
			/// </summary>
			public static Activity NewWithActivityTemplateID(Guid ActivityTemplateID)
			{
				var ret = New(new ParameterDictionary().AddTo("ActivityTemplateID", ActivityTemplateID));
				return ret;
			}

			#endregion

			#region ActivityTypeID Methods

			public static PagedResult<Full> GetByActivityTypeID(Guid ActivityTypeID, QueryModifier modifier = null)
			{
                modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ActivityTypeID", "System.Guid", ActivityTypeID.ToString()));
				return Search(modifier);
			}

			public static Activity NewWithActivityTypeID(Guid ActivityTypeID)
			{
				var ret = New(new ParameterDictionary().AddTo("ActivityTypeID", ActivityTypeID));
				return ret;
			}

			#endregion

			#region ParentSystemClassID Methods

			public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
			{
                modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
				return Search(modifier);
			}

			public static Activity NewWithParentSystemClassID(int ParentSystemClassID)
			{
				var ret = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
				return ret;
			}

			#endregion

			#region VolunteerEventID Methods

			public static PagedResult<Full> GetByVolunteerEventID(Guid VolunteerEventID, QueryModifier modifier = null)
			{
                modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("VolunteerEventID", "System.Guid", VolunteerEventID.ToString()));
				return Search(modifier);
			}

			public static Activity NewWithVolunteerEventID(Guid VolunteerEventID)
			{
				var ret = New(new ParameterDictionary().AddTo("VolunteerEventID", VolunteerEventID));
				return ret;
			}

			#endregion

			#region SupervisorPersonID Methods

			public static PagedResult<Full> GetBySupervisorPersonID(Guid SupervisorPersonID, QueryModifier modifier = null)
			{
                modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("SupervisorPersonID", "System.Guid", SupervisorPersonID.ToString()));
				return Search(modifier);
			}

			public static Activity NewWithSupervisorPersonID(Guid SupervisorPersonID)
			{
				var ret = New(new ParameterDictionary().AddTo("SupervisorPersonID", SupervisorPersonID));
				return ret;
			}

			#endregion

			#region Create

			/// <summary>
			/// Builds a default new record and then links it to its parent. AddTo and NewComposite
			/// rely on this to create the parent-linked side.
			/// </summary>
			public static Activity New(Guid ParentID, int ParentSystemClassID)
			{
				var obj = New();
				obj.ParentID = ParentID;
				obj.ParentSystemClassID = ParentSystemClassID;
				return obj;
			}
			#endregion


			#region ParentID Methods

			public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
			{
                modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Scans the activities returned for the parent, and writes only when none of them
			/// carries ActivityID. Example: if the parent holds A and B, AddTo(A, ...) returns
			/// Success with no write, while AddTo(C, ...) saves a new record with ID C, the parent
			/// link and otherwise default values.
			/// </summary>
			public static ValidationResultCollection AddTo(Guid ActivityID, Guid ParentID, int ParentSystemClassID)
			{
				bool found = false;
				var c = GetByParentID(ParentID, null);
				if (c != null && c.TotalRecords > 0)
					foreach (var o in c)
					{
						if (o.ActivityID == ActivityID)
						{
							found = true;
							break;
						}
					}

				if (!found)
				{
					var add = New(ParentID, ParentSystemClassID);
					add.ActivityID = ActivityID;
					return Update(add);
				}

				return ValidationResultCollection.Success;
			}

			/// <summary>
			/// Deletes every activity of the parent inside one transaction and stops at the first
			/// failed delete. Because the transaction completes only when all deletes succeeded, a
			/// late failure rolls back the earlier deletes as well.
			/// </summary>
			public static ValidationResultCollection DeleteByParentID(Guid ParentID)
			{
				using (var tran = TransactionHelper.NewReadCommitted())
				{
					var ret = ValidationResultCollection.Success;
					var c = GetByParentID(ParentID, null);
					if (c != null)
						foreach (var o in c)
						{
							var del = Delete(o, true);
							ret += del;
							if (!del.WasSuccessful)
								break;
						}


					if (ret.WasSuccessful)
						tran.Complete();
					return ret;
				}
			}
			#endregion
			#region Create and Update Composite

			/// <summary>
			/// The Join is saved only after the Target saved successfully, and the transaction
			/// commits only if both saves succeeded.
			/// </summary>
			public static ValidationResultCollection Update(Composite comp)
			{
				var ret = ValidationResultCollection.Success;
				using (var tran = TransactionHelper.NewReadCommitted())
				{
					ret += Update(comp.Target);
					if (ret.WasSuccessful)
					{
						ret += Update(comp.Join);
					}

					if (ret.WasSuccessful)
						tran.Complete();

				}
				return ret;
			}

			/// <summary>
			/// The parent filter is composed before Apply, and Apply must run while the context is
			/// still open.
			/// </summary>
			public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					var r = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
					return r.Apply(ctx, modifier);
				}
			}

			/// <summary>
			/// Joins search_query with itself on ActivityID and copies each column into a flat
			/// Composite. Target and Join are not set by this projection, so composites returned
			/// from here carry only the flat fields.
			/// </summary>
			public static IQueryable<Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
			{
				var set = search_query(ctx, modifier);
				var criteria = search_query(ctx, modifier);

				var q =
					set.Join(
						criteria,
						obj => obj.ActivityID,
						t => t.ActivityID,
						(obj, t) => new Composite
									{
										ActivityID = obj.ActivityID,
										ActivityTypeID = obj.ActivityTypeID,
										ActivityTemplateID = obj.ActivityTemplateID,
										ParentID = obj.ParentID,
										ParentSystemClassID = obj.ParentSystemClassID,
										Title = obj.Title,
										Description = obj.Description,
										Instructions = obj.Instructions,
										SupervisorPersonID = obj.SupervisorPersonID,
										VolunteerEventID = obj.VolunteerEventID,
										DefaultBlockSizeMinutes = obj.DefaultBlockSizeMinutes,
										Created = obj.Created,
										CreatedBy = obj.CreatedBy,
										Modified = obj.Modified,
										ModifiedBy = obj.ModifiedBy,
										ActivityTemplateTitle = obj.ActivityTemplateTitle,
										ActivityTypeTitle = obj.ActivityTypeTitle,
										ParentSystemClassTitle = obj.ParentSystemClassTitle,
										VolunteerEventTitle = obj.VolunteerEventTitle,
										SupervisorPersonTitle = obj.SupervisorPersonTitle,
										ParentTitle = obj.ParentTitle,
									});

				return q;
			}

			/// <summary>
			/// Filters on both IDs and returns the first match, or null when the parent has no such
			/// activity.
			/// </summary>
			public static Composite Get(Guid ActivityID, Guid ParentID)
			{
				var c = new QueryModifier();
				c.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				c.AddColumnFilter(new ColumnFilter("ActivityID", "System.Guid", ActivityID.ToString()));

				using (var ctx = NewDataContext)
				{
					var q = search_query_composite(ctx, c).Select(s => s);
					return q.Apply(ctx, c).FirstOrDefault();
				}
			}

			/// <summary>
			/// The target is created with its own new ActivityID. The join is a second new record
			/// carrying the parent link, and it is given that same ActivityID so both halves share
			/// one ID.
			/// </summary>
			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
			{
				var target = New();

				var join = New(ParentID, ParentSystemClassID);
				join.ActivityID = target.ActivityID;

				var newobj = new Composite(target, join);

				return newobj;
			}

			/// <summary>
			/// When Activity carries an ExpandsTrait, the dictionary it expands from From is
			/// applied to the composite. Without the trait the composite is returned unchanged.
			/// </summary>
			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
			{
				var ret = NewComposite(ParentID, ParentSystemClassID);
				var trait = TraitAttribute.CreateOn<ExpandsTrait, Activity>(ret.Target);
				if (trait != null)
					ret.ApplyDictionary(trait.Expand(From));

				return ret;
			}
			#endregion

			#region Misc


			/// <summary>
			/// Copies the composite's properties into two separate Activity instances and saves the
			/// target first. If that save throws FoundSimilar, the target is not saved, ret remains
			/// successful, and the join is pointed at the similar record's ActivityID. The join is
			/// then saved, and the transaction commits only on success.
			/// </summary>
			public static ValidationResultCollection UpdateComposite(Composite obj)
			{

				using (var tran = TransactionHelper.NewReadCommitted())
				{

					var target = new Activity();
					target.CopyProperties(obj);

					var join = new Activity();
					join.CopyProperties(obj);

					var ret = ValidationResultCollection.Success;

					try
					{
						ret += Activity.App.Update(target);
					}
					catch (FoundSimilar fs)
					{
						join.ActivityID = fs.SimilarObject.GetValue<Guid>("ActivityID");
					}

					if (ret.WasSuccessful)
						ret += Activity.App.Update(join);
					if (ret.WasSuccessful)
						tran.Complete();
					return ret;

				}
			}

			/// <summary>
			/// Builds an unsaved activity with a fresh ID and a 60-minute block size. When the
			/// template is found, its title, description, block size, category, supervisor and
			/// instructions overwrite those values. If the template is not found,
			/// ActivityTemplateID stays set but the other fields keep these starting values.
			/// </summary>
			public static Activity GetNew(Guid? ActivityTemplateID)
			{
				var ret = new Activity
				{
					ActivityID = Guid.NewGuid(),
					ActivityTemplateID = ActivityTemplateID,
                    DefaultBlockSizeMinutes = 60,
				};

				if (ActivityTemplateID.HasValue)
				{
					var t = ActivityTemplate.App.Get(ActivityTemplateID.Value);
					if (t != null)
					{
						ret.Title = t.Title;
						ret.Description = t.Description;
						ret.DefaultBlockSizeMinutes = t.DefaultBlockSizeInMinutes;
						ret.ActivityTypeID = t.ActivityTypeID;
						ret.SupervisorPersonID = t.SupervisorPersonID;
						ret.Instructions = t.Instructions;
					}
				}

				return ret;

			}

			public static ValidationResultCollection SetVolunteerEvent(Guid ActivityID, Guid VolunteerEventID)
			{
				var a = Get(ActivityID);
				a.VolunteerEventID = VolunteerEventID;
				return Update(a);
			}

			/// <summary>
			/// Saves the activity, then, if it has a template, creates one ActivityTimeSlot per
			/// template time slot with the block sizes, block counts, description and title copied
			/// across. Slot saves continue after a failed one and their results accumulate, but the
			/// transaction completes only if everything succeeded. Any exception propagates and
			/// leaves the transaction uncompleted.
			/// </summary>
			public static ValidationResultCollection CreateFromTemplate(Activity activity)
			{
				var ret = ValidationResultCollection.Success;
				using (var tran = TransactionHelper.NewReadCommitted())
				{
					try
					{
						ret = Update(activity);

						if (ret.WasSuccessful && activity.ActivityTemplateID.HasValue)
						{
							var tslots = ActivityTemplateTimeSlotTemplate.App.GetByActivityTemplateID(activity.ActivityTemplateID.Value, null);
							foreach (var ts in tslots)
							{
								var newts = ActivityTimeSlot.App.New(activity.ActivityID);
                                newts.BlockSizeInMinutes = ts.BlockSizeInMinutes;
                                newts.NeededBlocks = ts.NeededBlocks;
                                newts.MinimumBlocks = ts.MinimumBlocks;
                                newts.MaximumBlocks = ts.MaximumBlocks;
                                newts.TimeDescription = ts.TimeDescription;
                                newts.Title = ts.Title;
								ret += ActivityTimeSlot.App.Update(newts);
							}
						}

						if (ret.WasSuccessful)
							tran.Complete();
					}
					catch (Exception ex)
					{
						throw ex;
					}
				}
				return ret;
			}


			/// <summary>
			/// The activities the volunteer has signed up for, through any of their time slots.
			/// </summary>
			public static PagedResult<Full> GetVolunteerOpportunities(Guid? VolunteerID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					// This query is not executed here. It is composed into the Where below, so the
					// database evaluates it as a subquery. Withdrawn signups are not filtered out.
					var activityIDs = from s in ctx.tw_VolunteerSignups
									  join t in ctx.tw_ActivityTimeSlots on s.ActivityTimeSlotID equals t.ActivityTimeSlotID
									  where s.VolunteerID == VolunteerID
									  select t.ActivityID;
					return search_query(ctx, modifier).Where(a => activityIDs.Contains(a.ActivityID)).Apply(ctx, modifier);
				}
			}

			public static string ExportActivitiesToCSV(Guid? VolunteerID)
			{

				var modifier = new QueryModifier();
				// Sorts by BeginDate descending, then by Title ascending.
				modifier.Sorts = new List<SortBy>() { new SortBy() { PropertyName = "BeginDate", Direction = SortDirection.Descending }, new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending } };
				// Without a volunteer, every activity returned by Search is exported.
				var r = VolunteerID.HasValue ? GetVolunteerOpportunities(VolunteerID, modifier) : Search(modifier);

				var list = new List<string[]>();
				// Header row first, then one row per activity. The block size is written as its
				// integer text.
				list.Add(new string[] { "Title", "Description", "Activity Category", "Supervisor", "Block Size" });
				foreach (var a in r)
					list.Add(new string[] { a.Title, a.Description, a.ActivityTypeTitle, a.SupervisorPersonTitle, a.DefaultBlockSizeMinutes.ToString() });

				return CSV.MakePage(list.ToArray());
			}

			public static List<Full> GetLackingEvent()
			{
				using (var ctx = NewDataContext)
				{
					// ToList materializes the rows before the context is disposed. Returning the
					// bare query would fail once the using block ends.
					return search_query(ctx, null).Where(a => a.VolunteerEventID == null).ToList();
				}
			}
			#endregion

			/// <summary>
			/// The open volunteer opportunities: activities with block time slots (slots not using
			/// occurrences), each with BlocksTotal (the blocks those slots need) and BlocksAvailable
			/// (those not yet taken by signups, withdrawn ones aside). With a volunteer, HasSignups
			/// tells whether that volunteer has signed up for the activity.
			/// </summary>
			public static PagedResult<Full> GetNonOccurrenceVolunteerOpportunities(Guid? VolunteerID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					// Picks activities that own at least one slot whose UseOccurrences is false.
					// It stays a subquery in the same SQL statement.
					var activityIDs = ctx.tw_ActivityTimeSlots.Where(ts => !ts.UseOccurrences).Select(ts => ts.ActivityID);
					// The callback runs for each result row and queries ctx again, so every row
					// costs extra round trips, and the callback must finish before the using block
					// disposes the context.
					return search_query(ctx, modifier).Where(a => activityIDs.Contains(a.ActivityID)).Apply(ctx, modifier, a =>
					{
						var slots = ctx.tw_ActivityTimeSlots.Where(ts => ts.ActivityID == a.ActivityID && !ts.UseOccurrences);
						// Counts only signups that are tied to no occurrence, are not withdrawn,
						// and belong to one of this activity's block slots.
						var signups = ctx.tw_VolunteerSignups.Where(s => s.OccurrenceID == null && s.WithdrawnOn == null && slots.Select(ts => ts.ActivityTimeSlotID).Contains(s.ActivityTimeSlotID));
						// The int? cast makes Sum over an empty set give null instead of throwing,
						// and null then becomes 0.
						a.BlocksTotal = slots.Sum(ts => (int?)ts.NeededBlocks) ?? 0;
						// Example: slots needing 4 and 6 blocks give a BlocksTotal of 10. Active
						// signups of 3 and 9 blocks leave 10 - 12 = -2, which is clamped to 0.
						a.BlocksAvailable = Math.Max(0, a.BlocksTotal - (signups.Sum(s => (int?)s.NumberOfBlocks) ?? 0));
						// Without a volunteer, HasSignups keeps its default of false.
						if (VolunteerID.HasValue)
							a.HasSignups = signups.Any(s => s.VolunteerID == VolunteerID.Value);
						return a;
					});
				}
			}

			/// <summary>
			/// The activity for the portal's signup form: its block time slots (slots not using
			/// occurrences), each with the signups on it and, for the logged-in volunteer, the
			/// block summary (GetBlockSummaryFor), their blocks and whether they logged work on it.
			/// </summary>
			public static Full GetFullNonOccurrenceWithTimeSlotSummary(Guid ActivityID)
			{
				// Looked up before the context opens. When no volunteer is logged in, each slot
				// still receives its signups, but the per-volunteer fields are left at their
				// defaults.
				var volunteer = Volunteer.App.GetLoggedIn();
				using (var ctx = NewDataContext)
				{
					var activity = search_query(ctx, null).FirstOrDefault(a => a.ActivityID == ActivityID);
					if (activity == null) return null;
					// Only block slots, ordered by Title, are loaded and materialized so that each
					// one can be filled in below.
					activity.Slots = ActivityTimeSlot.App.search_query(ctx, null).Where(ts => ts.ActivityID == ActivityID && !ts.UseOccurrences).OrderBy(ts => ts.Title).ToList();
					foreach (var slot in activity.Slots)
					{
						slot.Signups = VolunteerSignup.App.search_query(ctx, null).Where(s => s.ActivityTimeSlotID == slot.ActivityTimeSlotID && s.OccurrenceID == null && s.WithdrawnOn == null).ToList();
						if (volunteer == null) continue;
						// Called separately for each slot. This call does not take the open ctx.
						var summary = ActivityTimeSlot.App.GetBlockSummaryFor(slot.ActivityTimeSlotID, volunteer.VolunteerID);
						slot.TotalMin = summary.TotalMin;
						slot.TotalMax = summary.TotalMax;
						slot.YourMin = summary.YourMin;
						slot.YourMax = summary.YourMax;
						slot.AlreadySignedUp = summary.AlreadySignedUp;
						slot.AlreadyLogged = summary.AlreadyLogged;
						slot.TotalMinDisplay = summary.TotalMinDisplay;
						slot.TotalMaxDisplay = summary.TotalMaxDisplay;
						slot.YourMinDisplay = summary.YourMinDisplay;
						slot.YourMaxDisplay = summary.YourMaxDisplay;
						slot.AlreadySignedUpDisplay = summary.AlreadySignedUpDisplay;
						slot.AlreadyLoggedDisplay = summary.AlreadyLoggedDisplay;
						slot.NeededBlocksDisplay = summary.NeededBlocksDisplay;
						// Uses the volunteer's first active signup on this slot. Blocks stays null
						// when the volunteer has none.
						var mine = slot.Signups.FirstOrDefault(s => s.VolunteerID == volunteer.VolunteerID);
						slot.HasSignup = mine != null;
						slot.Blocks = mine == null ? (int?)null : mine.NumberOfBlocks;
						slot.HasWorked = summary.AlreadyLogged > 0;
					}
					activity.HasSignups = activity.Slots.Any(s => s.HasSignup);
					// The button text follows HasSignups, which is true if any slot has a signup
					// from the logged-in volunteer.
					activity.SignupButtonTitle = activity.HasSignups ? "Change Signup" : "Signup for Time Slots";
					return activity;
				}
			}
		}
		#region SystemClasses
		public class SystemFilters
		{

            public SystemFilters()
            {
            }
        }
		#endregion

        #region X-Methods


        // A flat Full row plus references to the Target activity and its parent-linked Join. Both
        // constructors fill the flat fields from the two sources through ApplicationCommon.Apply
        // and then keep the references.
        [XmlType("ActivityComposite", Namespace = "https://www.schemas.example/schemas/ActivityComposite")]
        public class Composite : Full, IComposite<Activity, Activity>
        {
            public Composite()
            {
            }

            public Composite(tw_Activity obj, tw_Activity join)
            {
                ApplicationCommon.Apply(this, obj, join);

                this.Target = new Activity(obj);
                this.Join = new Activity(join);
            }

            public Composite(Activity obj, Activity join)
            {
                ApplicationCommon.Apply(this, obj, join);

                this.Target = obj;
                this.Join = join;
            }

            #region Properties

            public Activity Target { get; set; }

            public Activity Join { get; set; }

            /// <summary>
            /// These title properties redeclare Full's properties of the same names. A Composite
            /// read through a Full-typed reference therefore sees Full's copies, while
            /// search_query_composite sets these ones. ParentTitle is not redeclared, so it goes to
            /// Full's property.
            /// </summary>
            public string ActivityTemplateTitle { get; set; }

            public string ActivityTypeTitle { get; set; }

            public string ParentSystemClassTitle { get; set; }

            public string VolunteerEventTitle { get; set; }

            public string SupervisorPersonTitle { get; set; }

            #endregion

        }

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{

			/// <summary>
			/// An object that is not an Activity passes with Success. Any signup stops the delete
			/// at once, with a message giving the count. Otherwise, time slots are deleted only
			/// when Confirmed is true; without confirmation, a Confirm result lists how many slots
			/// would go, for example "&lt;b&gt;3&lt;/b&gt; Activity Time Slots will also be
			/// deleted."
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				ValidationResultCollection ret = ValidationResultCollection.Success;
				if (!(to_delete is Activity obj))
					return ret;

				using (var tran = TransactionHelper.NewReadCommitted())
				{
					var signups = VolunteerSignup.App.GetByActivityID(obj.ActivityID);
					if (signups.Count > 0)
					{
						ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Stop, Message = string.Format("Unable to delete; there are {0} signup(s) tied to this activity.", signups.Count) });
						// Returns before anything is written, so the uncompleted transaction has
						// nothing to roll back.
						return ret;
					}
					var msg = "";
					var totalrecords = 0;


					var atsc = ActivityTimeSlot.App.GetByActivityID(obj.ActivityID, null);

					if (atsc != null && atsc.TotalRecords > 0)
					{

						if (Confirmed)
						{
							foreach (var x in atsc)
								ret += ActivityTimeSlot.App.Delete(x.ActivityTimeSlotID, true);
						}
						else
						{

							totalrecords = atsc.TotalRecords.GetValueOrDefault();



							if (totalrecords > 0)
								msg += string.Format("<b>{0}</b> Activity Time Slots will also be deleted.<br/>", totalrecords);

						}
					}

					// The confirmation prompt is added only when there is slot text and no earlier
					// failure. The text embeds HTML line breaks and bold tags.
					if (!string.IsNullOrEmpty(msg) && ret.WasSuccessful)
						ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + msg });


					if (ret.WasSuccessful)
						tran.Complete();


					return ret;
				}
			}
		}

        // Activity plus the joined lookup titles and the figures computed for the portal. The
        // object and object[] constructors fill properties through ApplicationCommon.Apply.
        [XmlType("ActivityFull", Namespace = "https://www.schemas.example/schemas/ActivityFull")]
		public class Full : Activity, IExtend<Activity, Activity.Full>
        {
            #region Constructors

            public Full()
            {
            }

            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #endregion

            #region Base Methods

            #region Properties
            [DataField]
            [NiceName("Activity Template")]
            public string ActivityTemplateTitle { get; set; }
            [DataField]
            [NiceName("Activity Type")]
            public string ActivityTypeTitle { get; set; }
            [DataField]
            [NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }
            [DataField]
            [NiceName("Volunteer Event")]
            public string VolunteerEventTitle { get; set; }
            [DataField]
            [NiceName("Supervisor Person")]
            public string SupervisorPersonTitle { get; set; }
            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }
            [DataField]
            public string SignupButtonTitle { get; set; }
            [DataField]
            public bool HasSignups { get; set; }
            /// <summary>
            /// These lack DataField, unlike the titles above. BlocksAvailable and BlocksTotal are
            /// filled only by GetNonOccurrenceVolunteerOpportunities.
            /// </summary>
            public int AvailableTimeSlotCount { get; set; }
            public int AvailableMinutes { get; set; }
            public int BlocksAvailable { get; set; }
            public int BlocksTotal { get; set; }

            /// <summary>
            /// Filled only by GetFullNonOccurrenceWithTimeSlotSummary; other queries leave it null.
            /// </summary>
            public List<ActivityTimeSlot.Full> Slots { get; set; }

            #endregion

            #endregion

        }
        #endregion

        #region X-Picklists

        public class ActivityPickList : PickList
        {
            #region Base Methods

            /// <summary>
            /// Lists all activities sorted by Title, with the item value being ActivityID. An empty
            /// or null result returns a single "None to display" item that has no value. The key
            /// argument is not used.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var ret = new List<PickListItem>();
                var mod = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<Full> c = null;


                if (true)
					c = App.Search(mod);

				if (c == null || c.TotalRecords == 0)
					return new List<PickListItem>() { new PickListItem("None to display") };

                foreach (var a in c)
                    ret.Add(new PickListItem(a.Title.ToString(), a.ActivityID.ToString()));

                return ret;
            }

            /// <summary>
            /// Always reports Activity; the setter discards whatever is assigned.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(Activity); } set { } }

            public override Type FinderType
            {
                get
                {
					return typeof(ActivityView);
                }
            }

            #endregion
        }

        #endregion
    }
}
