/*
 * Stores and queries scheduled time spans (begin and end, normally in UTC) that belong to a parent
 * record, identified by ParentID together with ParentSystemClassID, with an optional recurrence
 * rule, template, content and capacity. The nested App class holds the static reads and writes;
 * most build on the inherited search_query plus a QueryModifier, and those that query directly
 * open a fresh PlatformDataContext through NewDataContext and dispose it before returning.
 * Multi-step writes run in a read-committed transaction that is completed only when every
 * accumulated ValidationResultCollection succeeded. Full adds lookup titles and per-query extras,
 * Composite pairs a Target and a Join occurrence, and CascadingDelete either blocks a delete or
 * handles its dependent rows first. Two picklists turn search results into labelled choices for
 * the editor.
 */
using System;
using System.Data.Linq;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Objects.ExtendedCare;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The trait attributes tie this type to its table row type and to an attendance lookup by
	/// name; the CascadingDelete attribute below attaches the nested CascadingDelete class, whose
	/// OnBeforeDelete hook is defined at the end of this type.
	/// </summary>
	[Galsanex.Common.Lib.Application.JoinTrait( typeof( tw_Occurrence ), typeof( OccurrencesTrait ) )]

    [AttendanceTakenForTrait(typeof(Platform.Application.Attendance.App), "GetAttendeesForOccurrence", typeof(SchoolDay), Order = 0)] //Order=1 NEVER If you expect large results

	[GenerateOrder(
		"OccurrenceID", "ParentID", "ParentSystemClassID", "TagFilterID", "RecurrenceRuleID", "RecurrenceException",
		"Title", "Description",  "BeginDateTime", "EndDateTime",
		"Status", "Cancelled", "TemplateID", "ContentID",
		"UseEventAlarm",
		"Active", "AllDay", "RemoteID"
	)]
    [Occurrence.CascadingDelete]
    public class Occurrence : GalsanexPlatformObject<Occurrence, tw_Occurrence>, IFilterable, ITitleAndDescription
	{
		/// <summary>
		/// The primary key gets a new GUID when a record is created. NewComposite copies one such
		/// key onto a second object, so the Target and Join of a composite share this value.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NEW_GUID)]
        [IsRequired]
		[NiceName("Occurrence"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public Guid OccurrenceID { get; set; }

        /// <summary>
        /// This is the owning record that nearly every App lookup filters on (GetByParentID,
        /// SearchComposites, the per-day and per-session reads). ParentSystemClassID tells which
        /// kind of record it is.
        /// </summary>
        [IsRequired]
		[NiceName("Item Title"), Sortable, DataField, DoNotEncode]
		public Guid ParentID { get; set; }

		/// <summary>
		/// The value is chosen from the system class picklist, and the foreign key resolves it to
		/// SystemClass.Title, which is exposed as ParentSystemClassTitle on Full.
		/// </summary>
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.SELECT)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [IsRequired]
		[NiceName("Item Type"), Sortable, DataField, DoNotEncode]
		public int ParentSystemClassID { get; set; }

        /// <summary>
        /// This is optional; the foreign key reads the rule's Frequency column into
        /// RecurrenceRuleTitle, which is shown on Full and copied by search_query_composite.
        /// </summary>
        [PicklistField(PicklistName = typeof(Galsanex.Platform.Application.RecurrenceRule.RecurrenceRulePickList), Mode = PicklistMode.OptionsBox)]
		[ForeignKey( typeof( RecurrenceRule ), "Frequency", "RecurrenceRuleTitle", "RecurrenceRule" )]
		[NiceName( "Recurrence Rule" ), Sortable, DataField, DoNotEncode]
		public Guid? RecurrenceRuleID {get; set;}

        /// <summary>
        /// Defaults to false for new records and is stored as a required flag next to
        /// RecurrenceRuleID.
        /// </summary>
        [IsRequired]
        [NiceName("Rule Exception?"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool RecurrenceException { get; set; }

		/// <summary>
		/// Title and Description are the two text columns the search can match; the volunteer
		/// conflict check overwrites Title on its returned copies.
		/// </summary>
		[NiceName( "Title" ), Sortable, DataField, DoNotEncode, Searchable]
		public string Title{get;set;}

		/// <summary>
		/// Update(Guid, ParameterDictionary, bool) replaces every double quote in an incoming
		/// Description with the HTML entity before saving.
		/// </summary>
		[NiceName( "Description" ), Sortable, DataField, DoNotEncode, IsTextArea, Searchable]
		public string Description{get;set;}

        /// <summary>
        /// Begin and end default to the creation time. The day-bound queries compare them against
        /// client-day bounds converted to UTC, and the display helpers convert them back to client
        /// time.
        /// </summary>
        [IsRequired]
        [NiceName("Begin Date Time"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.NOW)]
        [DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDateLongTime), ManagedDateTime]
        public DateTime BeginDateTime { get; set; }
		
        /// <summary>
        /// The only ordering check in this class, end not before begin, runs in the
        /// dictionary-based Update, and only when both times are present in the changes.
        /// </summary>
        [IsRequired]
        [NiceName("End Date Time"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.NOW)]
        [DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDateLongTime), ManagedDateTime]
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// The string is limited to 10 characters and defaults to an empty string rather than null;
        /// New(...) with a title also sets it to string.Empty.
        /// </summary>
        [NiceName("Status"), Sortable, DataField, DoNotEncode, StringLength(10), Searchable]
        [NewValue("")]
        public string Status { get; set; }

        /// <summary>
        /// Defaults to false; nothing in this class reads it when filtering.
        /// </summary>
        [IsRequired]
        [NiceName("Cancelled"), Sortable, DataField, DoNotEncode, BoolDisplay( "Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Cancelled { get; set; }

        /// <summary>
        /// Optional template, resolved through the foreign key into TemplateTitle for display.
        /// </summary>
        [PicklistField( PicklistName = typeof( Template.TemplatePickList ), Mode = PicklistMode.OptionsBox )]
        [ForeignKey(typeof(Template), "Title", "TemplateTitle", "Template")]
		[NiceName("Template"), Sortable, DataField, DoNotEncode]
		public Guid? TemplateID {get; set;}

		/// <summary>
		/// Unlike TemplateID, no foreign key or picklist is declared here, so there is no title
		/// lookup for ContentID.
		/// </summary>
		[NiceName("Content"), Sortable, DataField, DoNotEncode]
		public Guid? ContentID {get; set;}

        /// <summary>
        /// Inactive records are still returned by the generic searches. GetListByDateRangeAndEvent
        /// and the session picklist filter on Active == true, and Deactivate/Activate flip it. The
        /// display strings are HTML spans.
        /// </summary>
        [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay( "<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
		public bool Active {	get;set;	}

		/// <summary>
		/// Defaults to false; the time-display helpers in this class always print clock times
		/// whatever this flag holds.
		/// </summary>
		[NiceName("All Day"), Sortable, DataField, DoNotEncode, BoolDisplay( "Yes", "No", "unknown")]
        [NewValue(false)]
		public bool AllDay {get;set;}

		/// <summary>
		/// When this is null, GetForActivityTimeSlot falls back to the parent time slot's
		/// NeededBlocks as the denominator of FilledStatus.
		/// </summary>
		[NiceName("Capacity"), Sortable, DataField, DoNotEncode]
		public int? Capacity { get; set; }

		/// <summary>
		/// Free-text identifier with no length limit or lookup declared.
		/// </summary>
		[NiceName("Remote"), Sortable, DataField, DoNotEncode]
		public string RemoteID {get;set;}

        /// <summary>
        /// Created and Modified default to the current time and, with their By columns, are
        /// Disabled for editing; nothing in this class sets them explicitly.
        /// </summary>
        [IsRequired]
		[NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.NOW)]
        [DatetimeDisplay(Display=DatetimeDisplayEnum.FriendlyDateTime)]
        public DateTime Created { get; set; }

		[NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
		public Guid? CreatedBy {get; set;}

        [IsRequired]
		[NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.NOW)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.FriendlyDateTime)]
        public DateTime Modified { get; set; }

		[NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
		public Guid? ModifiedBy {get; set;}

		/// <summary>
		/// The parameterless constructor exists so NewDataContext can create a throwaway instance
		/// just to reach GetDataContext.
		/// </summary>
		public Occurrence()
		{
		}

		/// <summary>
		/// Wraps a table row; LINQ projections such as GetAllForVolunteer and
		/// GetListByDateRangeAndEvent build their results through this constructor.
		/// </summary>
		public Occurrence(tw_Occurrence obj) : base( obj )
		{
		}

		/// <summary>
		/// Each call builds a new context on the configured connection string. CommandTimeout is in
		/// seconds, so 36000 allows a single command to run for up to 10 hours.
		/// </summary>
		public override DataContext GetDataContext(  )
		{
			return new PlatformDataContext( GetConnectionString() ) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// Every read returns a brand-new context, so callers own it and must dispose it, as the
		/// using blocks and try/finally blocks in App do.
		/// </summary>
		protected	static PlatformDataContext NewDataContext
		{
			get
			{
				return new Occurrence().GetDataContext() as PlatformDataContext;
			}
		}

        public override Type GetEditorViewType()
        {
            return typeof(Galsanex.Platform.Application.Views.OccurrenceView);
        }

        /// <summary>
        /// This is reachable only through IFilterable. The filter or condition id becomes the
        /// modifier's FilterID, and the count is taken over the search query after Apply, inside a
        /// context that is disposed on return.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;

            using (PlatformDataContext ctx = NewDataContext)
            {
                var q = App.search_query(ctx, modifier);
                int int32 = q.Apply(ctx, modifier).Count();

                return int32;
            }
        }

        public override int GetSystemClassId()
        {
            return 510;
        }

        public override string SecurableName
        {
            get
            {
                return "Occurrence";
            }
        }

        #region Application
        /// <summary>
        /// This is the CRUD logic for Occurrence keyed by Guid, returning Full for searches.
        /// Search, New, Get, Update, Delete, search_query and table come from the generic base, and
        /// every method here is static.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<Occurrence, tw_Occurrence, Full, Guid, App>
        {
            #region Public Interface
            /// <summary>
            /// Returns the occurrences that are not yet linked to the given resource, filtered,
            /// sorted and paged by the modifier.
            /// </summary>
            public static PagedResult<Full> GetNotInResource(Guid ResourceID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var table = ResourceJoinOccurrence.App.table(ctx);
                   
                    // The subquery over ResourceJoinOccurrence is left unmaterialized, so LINQ to
                    // SQL sends the exclusion to the database as part of one query instead of
                    // loading the join table.
                    var q = search_query(ctx, modifier).Where( a=> !table.Where( b=>b.ResourceID == ResourceID ).Select( b=> b.OccurrenceID ).Contains( a.OccurrenceID ) );
                    return q.Apply(ctx, modifier);
                }
            }
            
            /// <summary>
            /// This is the same anti-join as GetNotInResource, but it excludes occurrences already
            /// joined to the given extended-care session group.
            /// </summary>
            public static PagedResult<Full> GetNotInExtendedCareSessionGroup(Guid ExtendedCareSessionGroupID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var table = ExtendedCareSessionGroupJoinOccurrence.App.table(ctx);

                    var q = search_query(ctx, modifier).Where( a=> !table.Where( b=>b.ExtendedCareSessionGroupID== ExtendedCareSessionGroupID ).Select( b=> b.OccurrenceID ).Contains( a.OccurrenceID ) );
                    return q.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// A null modifier is replaced with a new one. Otherwise the filter is added to the
            /// caller's own modifier object, which keeps it if that object is reused. The same
            /// pattern holds for the other GetBy methods below.
            /// </summary>
            public static PagedResult<Full> GetByRecurrenceRuleID(Guid RecurrenceRuleID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("RecurrenceRuleID", "System.Guid", RecurrenceRuleID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// The base New applies the dictionary as preset values on an unsaved object; nothing
            /// is written until Update is called.
            /// </summary>
            public static Occurrence NewWithRecurrenceRuleID(Guid RecurrenceRuleID)
            {
                Occurrence obj = New(new ParameterDictionary().AddTo("RecurrenceRuleID", RecurrenceRuleID));

                return obj;
            }

            /// <summary>
            /// The integer id is sent as a string column filter typed System.Int32, so the column
            /// filter layer handles the parsing.
            /// </summary>
            public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Returns an unsaved object with only the parent class preset; ParentID still has to
            /// be set before saving.
            /// </summary>
            public static Occurrence NewWithParentSystemClassID(int ParentSystemClassID)
            {
                Occurrence obj = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));

                return obj;
            }

            /// <summary>
            /// Filters by template through the same column-filter path as the other GetBy methods.
            /// </summary>
            public static PagedResult<Full> GetByTemplateID(Guid TemplateID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("TemplateID", "System.Guid", TemplateID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Returns an unsaved object with only the template preset.
            /// </summary>
            public static Occurrence NewWithTemplateID(Guid TemplateID)
            {
                Occurrence obj = New(new ParameterDictionary().AddTo("TemplateID", TemplateID));

                return obj;
            }


            /// <summary>
            /// Starts from the base New, so a fresh OccurrenceID and the other NewValue defaults
            /// apply, then sets the parent. AddTo and NewComposite build on this.
            /// </summary>
            public static Occurrence New(Guid ParentID, int ParentSystemClassID)
            {
                Occurrence obj = New();

                obj.ParentID = ParentID;
                obj.ParentSystemClassID = ParentSystemClassID;

                return obj;
            }
            
            /// <summary>
            /// This is the central parent lookup used by AddTo, DeleteByParentID, DeleteByEvent,
            /// GetTodayForExtendedCare and the session picklist.
            /// </summary>
            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// This makes linking idempotent: it scans the parent's occurrences for the given id
            /// and inserts a new row with that exact id only when none is found. Example: calling
            /// it twice with the same ids saves once, and the second call returns Success without
            /// writing.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid OccurrenceID, Guid ParentID, int ParentSystemClassID)
            {
                bool found = false;

                var all = GetByParentID(ParentID, null);

                // A null result or a zero TotalRecords leaves found false, so the record is
                // created.
                if (all != null && all.TotalRecords > 0)
                {
                    foreach (var v in all)
                    {
                        if (v.OccurrenceID == OccurrenceID)
                        {
                            found = true;
                            break;
                        }
                    }

                }

                if (!found)
                {
                    var obj = New(ParentID, ParentSystemClassID);
                    // Overwriting the GUID that New generated makes the saved row carry the
                    // caller's OccurrenceID.
                    obj.OccurrenceID = OccurrenceID;

                    return Update(obj);
                }

                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Deletes every occurrence of the parent with Confirmed set, adding each result into
            /// ret and stopping at the first failure. The transaction is completed only if all
            /// deletes succeeded. With no occurrences, ret stays Success and the scope completes.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID( Guid ParentID )
            {
                using ( var ts = TransactionHelper.NewReadCommitted() )
                {
                    ValidationResultCollection ret = ValidationResultCollection.Success;

                    var all = GetByParentID( ParentID, null );

                    if ( all != null )
                    {
                        foreach ( var v in all )
                        {
                            var res = Delete( v, Confirmed: true );

                            ret = ret + res;

                            if ( !res.WasSuccessful )
                            {
                                break;
                            }
                        }
                    }

                    if ( ret.WasSuccessful )
                        ts.Complete();

                    return ret;
                }
            }

            /// <summary>
            /// Saves Target first and Join only if Target succeeded, both inside one transaction
            /// that is completed only when both succeeded.
            /// </summary>
            public static ValidationResultCollection Update(Composite comp)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    ret += Occurrence.App.Update(comp.Target);

                    if (ret.WasSuccessful)
                    {
                        ret += Occurrence.App.Update(comp.Join);
                    }

                    if (ret.WasSuccessful)
                        ts.Complete();
                }

                return ret;
            }

            /// <summary>
            /// The parent filter is applied on top of the composite query before Apply does the
            /// modifier's filtering, sorting and paging.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using ( PlatformDataContext ctx = NewDataContext )
                {
                    var raw = search_query_composite(ctx, modifier ).Where( s=>s.ParentID == ParentID);
                    return raw.Apply( ctx, modifier );
                }
            }

            /// <summary>
            /// Both sides come from the same search query with the same modifier. Because
            /// OccurrenceID is the primary key, each row matches only itself, so one Composite
            /// results per occurrence. Only the left side's columns are copied, and Target and Join
            /// are left unset in these projections.
            /// </summary>
            public	static IQueryable<Composite> search_query_composite ( System.Data.Linq.DataContext ctx, QueryModifier modifier )
            {
                var q = App.search_query(ctx, modifier);
                var j = App.search_query(ctx, modifier);

                var volq = from obj in q
                           join t in j on obj.OccurrenceID equals t.OccurrenceID
                           select new Composite
                           {
                               OccurrenceID = obj.OccurrenceID,
                               ParentID = obj.ParentID,
                               ParentSystemClassID = obj.ParentSystemClassID,
                               RecurrenceRuleID = obj.RecurrenceRuleID,
                               RecurrenceException = obj.RecurrenceException,				
                               Title = obj.Title,
                               Description = obj.Description,
                               BeginDateTime = obj.BeginDateTime,
                               EndDateTime = obj.EndDateTime,
                               Status = obj.Status,
                               Cancelled = obj.Cancelled,
                               TemplateID = obj.TemplateID,
                               ContentID = obj.ContentID,
                               Active = obj.Active,
                               AllDay = obj.AllDay,
                               Capacity = obj.Capacity,
                               RemoteID = obj.RemoteID,				
                               Created = obj.Created,
                               CreatedBy = obj.CreatedBy,
                               Modified = obj.Modified,
                               ModifiedBy = obj.ModifiedBy,
                               RecurrenceRuleTitle = obj.RecurrenceRuleTitle,
                               ParentSystemClassTitle = obj.ParentSystemClassTitle,
                               TemplateTitle = obj.TemplateTitle,
                               ParentTitle = obj.ParentTitle
                           };

                return volq;
            }

            /// <summary>
            /// Both ids go in as column filters on a fresh modifier; the result is null when no
            /// occurrence with that id belongs to that parent.
            /// </summary>
            public static Composite Get(Guid OccurrenceID, Guid ParentID)
            {
                QueryModifier modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("OccurrenceID", "System.Guid", OccurrenceID.ToString()));

                using (PlatformDataContext ctx = NewDataContext)
                {
                    var raw = search_query_composite(ctx, modifier).Select(s => s);
                    return raw.Apply(ctx, modifier).FirstOrDefault();
                }
            }


            /// <summary>
            /// Creates two unsaved objects: a plain new occurrence, and one with the parent set
            /// whose OccurrenceID is overwritten with the first one's. The composite wraps both as
            /// Target and Join without saving either.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                Occurrence occur = Occurrence.App.New();
                Occurrence junction = Occurrence.App.New(ParentID, ParentSystemClassID);
                junction.OccurrenceID = occur.OccurrenceID;

                Composite composite = new Occurrence.Composite(occur, junction);

                return composite;
            }

            /// <summary>
            /// If Occurrence carries an ExpandsTrait, its expansion of From is applied to the
            /// composite as a property dictionary; otherwise the composite is returned as
            /// NewComposite built it.
            /// </summary>
            public	static Composite NewComposite( Guid ParentID, int ParentSystemClassID, string From )
            {
                Composite comp = NewComposite( ParentID, ParentSystemClassID );

                var expandsift = TraitAttribute.CreateOn<ExpandsTrait, Occurrence>(comp.Target);

                if (expandsift != null)
                   comp.ApplyDictionary(expandsift.Expand(From));       

                return comp;
            }

            /// <summary>
            /// Copies the composite's values into two separate objects and saves them in one
            /// transaction. If saving the first throws FoundSimilar, the Join is pointed at the
            /// existing similar record's OccurrenceID and ret is unchanged, so the Join is still
            /// saved.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    Occurrence occur = new Occurrence();
                    occur.CopyProperties( obj );

                    Occurrence join = new Occurrence();
                    join.CopyProperties( obj );

                    ValidationResultCollection ret = ValidationResultCollection.Success;

                    try
                    {
                        ret += Occurrence.App.Update(occur);
                    }
                    catch ( FoundSimilar fs )
                    {
                        // Example: if a matching record with id X already exists, the new
                        // occurrence is not saved, and the Join row is written with OccurrenceID
                        // X.
                        join.OccurrenceID = fs.SimilarObject.GetValue<Guid>( "OccurrenceID" );
                    }

                    if ( ret.WasSuccessful )
                        ret += Occurrence.App.Update( join );                    
                        
                    if ( ret.WasSuccessful )
                        ts.Complete();

                    return ret;
                }
            }

            /// <summary>
            /// Finds the parent's occurrence that begins on the given client-time day. The day's
            /// start and end are converted to UTC with the client time zone setting before
            /// comparing with the stored begin times, and both bounds are inclusive.
            /// </summary>
            public static Full GetForParentAndDay(Guid ParentID, DateTime Date)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var start = Date.MakeStartDate();
                    var end = Date.MakeEndDate();
                    
                    var timezone = ClientSettingBase<TimeZoneInfo, ClientSettings.Timezone>.GetValue(); 
                    
                    start = DateTimeHelper.ConvertClientTimeToUTC( start, timezone );
                    end = DateTimeHelper.ConvertClientTimeToUTC( end, timezone );

                    var q = search_query(ctx,null).Where( o=>o.ParentID == ParentID && o.BeginDateTime >= start && o.BeginDateTime <= end );
                    // No ordering is applied, so when several occurrences begin that day the
                    // database decides which one is returned; null means none.
                    return q.FirstOrDefault();
                }
            }

            /// <summary>
            /// Returns slim Full rows for a time slot parent with FilledStatus as
            /// "signups/capacity". Example: 3 volunteer signups with Capacity null and the slot's
            /// NeededBlocks 5 gives "3/5"; with Capacity 4 it gives "3/4".
            /// </summary>
            public static PagedResult<Full> GetForActivityTimeSlot(Guid ParentID, QueryModifier modifier = null)
            {
                var ctx = NewDataContext;

                try
                {
                    // Both counts are correlated subqueries inside the projection, so they run in
                    // SQL per row rather than as one extra call per occurrence.
                    var q = search_query(ctx, modifier).Where(o => o.ParentID == ParentID).Select(o => new Full
                    {
                        OccurrenceID = o.OccurrenceID,
                        Title = o.Title,
                        Description = o.Description,
                        BeginDateTime = o.BeginDateTime,
                        EndDateTime = o.EndDateTime,
                        FilledStatus = ctx.tw_VolunteerSignups.Where(vs => vs.OccurrenceID == o.OccurrenceID).Count().ToString() + "/" + (
                            o.Capacity ?? ctx.tw_ActivityTimeSlots.Where(ats => ats.ActivityTimeSlotID == ParentID).Select(ats => ats.NeededBlocks).FirstOrDefault()
                        )
                        .ToString()
                    });

                    return q.Apply(ctx, modifier);
                }
                finally
                {
                    // The try/finally disposes the context just as a using block would, even when
                    // Apply throws.
                    if (ctx != null)
                        ctx.Dispose();
                }
            }

            /// <summary>
            /// HasAttendance is true when at least one attendance row whose ParentID is this
            /// occurrence has an arrival or a departure status set. Rows with neither status do not
            /// count.
            /// </summary>
            public static PagedResult<Full> GetForCourseOccurrences(Guid ParentID, QueryModifier modifier = null)
            {
                var ctx = NewDataContext;
                try
                {
                    var q = search_query(ctx, modifier).Where(o => o.ParentID == ParentID).Select(o => new Full
                    {
                        OccurrenceID = o.OccurrenceID,
                        Title = o.Title,
                        Description = o.Description,
                        BeginDateTime = o.BeginDateTime,
                        EndDateTime = o.EndDateTime,
                        HasAttendance = ctx.tw_Attendances.Where(a => a.ParentID == o.OccurrenceID).Where(a => a.ArrivalStatusID != null || a.DepartureStatusID != null).Count() > 0
                    });

                    return q.Apply(ctx, modifier);
                }
                finally
                {
                    if (ctx != null)
                        ctx.Dispose();
                }
            }

            /// <summary>
            /// The stored UTC times are first shifted into the client time zone, then formatted by
            /// the client-date overload.
            /// </summary>
            public	static string MakeOccurrenceTimeDisplayFromUtcDates( DateTime BeginDateTime, DateTime EndDateTime )
            {
                var client_begin = BeginDateTime.NormalizeToClientTimezone();
                var client_end = EndDateTime.NormalizeToClientTimezone();

                return MakeOccurrenceTimeDisplayFromClientDates( client_begin, client_end );                
            }
            
            /// <summary>
            /// When both times fall on the same client date, the output is "&lt;short date&gt; from
            /// &lt;begin time&gt; to &lt;end time&gt;"; otherwise both dates are printed, each
            /// followed by its time.
            /// </summary>
            public static string MakeOccurrenceTimeDisplayFromClientDates( DateTime BeginDateTime, DateTime EndDateTime )
            {
                var begintimemins = DateTimeHelper.ExtractTime( BeginDateTime );
                var endtimemins = DateTimeHelper.ExtractTime( EndDateTime );
                
                var begindate = BeginDateTime.ToProperString();
                var enddate = EndDateTime.ToProperString();
                
                //on the same day, show times of day
                if ( begindate == enddate )
                    return string.Format( "{0:d} from {1} to {2}", Convert.ToDateTime(begindate), DateTimeHelper.MakeHumanTime( begintimemins ), DateTimeHelper.MakeHumanTime( endtimemins ) );
                else
                    return string.Format( "{0:d} {1} to {2:d} {3}", Convert.ToDateTime(begindate), DateTimeHelper.MakeHumanTime( begintimemins ), Convert.ToDateTime(enddate), DateTimeHelper.MakeHumanTime( endtimemins ) );
            }

            /// <summary>
            /// Returns null when Others is null or empty, never an empty list. Otherwise it returns
            /// Full copies of each other occurrence that overlaps Check, titled from its time slot
            /// and given a client-time DateDisplay.
            /// </summary>
            public static List<Full> FindConflictsForVolunteerSignups( Occurrence Check, List<Occurrence> Others, List<ActivityTimeSlot.Full> TimeSlots )
            {
                if ( Others == null || Others.Count == 0 )
                    return null;

                var occurs = new List<Full>();

                foreach (var occur in Others)
                {
                    // The occurrence being checked is skipped by id, so it never conflicts with
                    // itself.
                    if (occur.OccurrenceID == Check.OccurrenceID)
                        continue;


                    //if begin date occurs before check's end date and end date is after check's begin date, its conflicted
                    if (occur.BeginDateTime < Check.EndDateTime && occur.EndDateTime > Check.BeginDateTime)
                    {				   
                        // Each conflicting occurrence's ParentID is expected to match a slot in
                        // TimeSlots, since slot.Title is read right after without a null check.
                        var slot = TimeSlots.Where( x=>x.ActivityTimeSlotID == occur.ParentID ).FirstOrDefault();

                        var full = new Full( occur );
                        full.Title = string.Format( "{0} ({1})", slot.Title, slot.ActivityTitle );
                        full.DateDisplay = MakeOccurrenceTimeDisplayFromUtcDates( full.BeginDateTime, full.EndDateTime );

                        occurs.Add( full );
                    }

                }

                return occurs;
            }

            /// <summary>
            /// Joins every occurrence to the volunteer's signups with no Active filter, giving one
            /// entry per matching signup row.
            /// </summary>
            public static List<Occurrence> GetAllForVolunteer(Guid VolunteerID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var all_occurs = ctx.tw_Occurrences;

                    var volq = from volo in all_occurs
                               join vs in ctx.tw_VolunteerSignups on volo.OccurrenceID equals vs.OccurrenceID
                               where vs.VolunteerID == VolunteerID
                               select new Occurrence(volo);

                    return volq.ToList();
                }
            }
             
            /// <summary>
            /// Rejects an empty ParentID through the validation helper, then returns an unsaved
            /// Full built from the base New with the given fields, Active set to true and Status
            /// set to an empty string.
            /// </summary>
            public static Full New(Guid ParentID, int ParentSystemClassID, string Title, string Description, Guid? ContentID, Guid? TemplateID)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Occurrence>(ParentID, "EventID", "GetNew", true);

                var obj = new Occurrence.Full( Occurrence.App.New() )
                {
                    ParentID = ParentID,
                    ParentSystemClassID = ParentSystemClassID,
                    Title = Title,
                    Description = Description,
                    ContentID = ContentID,
                    TemplateID = TemplateID,
                    Active = true,
                    Status = string.Empty
                };

                return obj;
            }
           
            /// <summary>
            /// Returns null for null input; otherwise it returns the begin/end span text without
            /// time zone conversion. OccurrencePickList uses this as its item label.
            /// </summary>
            public static string MakeNiceDisplayTitle(Occurrence occur)
            {
                if ( occur == null )
                    return null;

                return occur.BeginDateTime.MakeOccurrenceSpanDisplay( occur.EndDateTime );
            }

            /// <summary>
            /// This is the same as MakeNiceDisplayTitle but uses the span helper that normalizes to
            /// the client time zone.
            /// </summary>
            public static string MakeNiceDisplayTitleWithNormalizeToClient(Occurrence occur)
            {
                if ( occur == null )
                    return null;

                return occur.BeginDateTime.MakeOccurrenceSpanDisplayNormalizeTo( occur.EndDateTime );
            }
                        

            /// <summary>
            /// Escapes quotes in Description, rejects an end before the begin when both are in
            /// Changes, then applies the changes by key. An invalid range returns before the
            /// transaction is completed, and any exception is added to the returned results instead
            /// of being thrown.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes, bool DontAddResources)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;

                try
                {
                    using (var ts = TransactionHelper.NewReadCommitted())
                    {
                        using (PlatformDataContext ctx = NewDataContext)
                        {
                            var desc = Changes.GetValueOr<string>( "Description", null );

                            if ( !string.IsNullOrEmpty( desc ) )
                                Changes["Description"] = desc.Replace( "\"", "&quot;" );

                            var begin = Changes.GetValueOr<DateTime?>("BeginDateTime", null);
                            var end = Changes.GetValueOr<DateTime?>("EndDateTime", null);

                            // Only the incoming values are compared. Example: changing just
                            // EndDateTime to a time before the stored begin passes this check,
                            // because begin is absent from Changes.
                            if (begin.HasValue && end.HasValue)
                            {
                                if (end < begin)
                                    ret += ValidationResult.InvalidField("EndDateTime", "The end date cannot be before the begin date!");
                            }

                            if (!ret.WasSuccessful)
                                return ret;


                            //SET INFO
                            ret += Occurrence.App.Update(PrimaryKeyID, Changes);			

                            if (ret.WasSuccessful)
                                ts.Complete();

                        }
                    }
                }
                catch ( Exception ex )
                {
                    ret.Add( ex );
                }

                return ret;
            }

            /// <summary>
            /// Bounds are widened to whole days, and then active occurrences of the parent that
            /// overlap the range are kept. Example: with a begin only, anything ending after that
            /// day's start qualifies; with neither bound, all active occurrences are returned.
            /// </summary>
            public static List<Occurrence> GetListByDateRangeAndEvent(Guid ParentID, DateTime? BeginDateTime, DateTime? EndDateTime)
            {

                if (BeginDateTime.HasValue)
                    BeginDateTime = BeginDateTime.Value.MakeStartDate();

                if (EndDateTime.HasValue)
                    EndDateTime = EndDateTime.Value.MakeEndDate();

                 using (PlatformDataContext ctx = NewDataContext)
                 {
                    // Inactive rows are excluded in SQL; everything else for the parent is loaded
                    // before the date predicates run.
                    var evos = ctx.tw_Occurrences.Where( evo=>evo.Active == true && evo.ParentID == ParentID ).Select( evo => new Occurrence( evo ) );

                    // Using Func rather than an expression tree makes the Where calls below run in
                    // memory on the loaded occurrences, not in the database.
                    Func<Occurrence, bool> predicate_min = o =>
                    {
                        return o.BeginDateTime < EndDateTime;
                    };

                    Func<Occurrence, bool> predicate_max = o =>
                    {
                        return o.EndDateTime > BeginDateTime;
                    };

                    if (BeginDateTime != null)
                    {
                        if (EndDateTime == null)
                        {
                            var toEdit = evos.Where(predicate_max).ToList();
                            return toEdit;
                        }
                        else
                        {
                            var toEdit2 = evos.Where(predicate_max).Where(predicate_min).ToList();
                            return toEdit2;
                        }
                    }
                    else if (EndDateTime != null)
                    {
                        var toEdit3 = evos.Where(predicate_min).ToList();
                        return toEdit3;
                    }
                    else
                    {
                        var toEdit4 = evos.ToList();
                        return toEdit4;
                    }
                }
            }

            /// <summary>
            /// Requires a non-empty EventID, then deletes each occurrence in the parent's PagedData
            /// within one transaction, stopping at the first failure. Exceptions become a single
            /// result with the message prefixed.
            /// </summary>
            public static ValidationResultCollection DeleteByEvent(Guid EventID)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;

                ValidateParameter.EnsureGuidIsNotEmpty<Occurrence>(EventID, "EventID", "DeleteByEvent", true);

                try
                {
                    using (var ts = TransactionHelper.NewReadCommitted())
                    {
                        var all = GetByParentID(EventID, null);
                    
                        if ( all != null )
                        {
                            foreach ( var v in all.PagedData )
                            {
                                // Deletion goes by id with the flag set to true, matching the
                                // Confirmed: true delete used in DeleteByParentID.
                                ret += Occurrence.App.Delete(v.OccurrenceID, true);

                                if (!ret.WasSuccessful)
                                    break;
                            }
                        }


                        if (ret.WasSuccessful)
                            ts.Complete();
                    }
                }
                catch (Exception ex)
                {
                    ret += ValidationResultCollection.CreateException("Could not delete event occurrences because: " + ex.Message);
                }

                return ret;
            }

            /// <summary>
            /// Collects, across every extended-care session, the occurrences that lie wholly within
            /// the client's current day, and tags each one with its session id. It queries once per
            /// session.
            /// </summary>
            public static List<Occurrence.Full> GetTodayForExtendedCare(Guid ExtendedCareID)
            {
                List<Occurrence.Full> all_ecs = new List<Full>();

                var all_sessions = ExtendedCareSession.App.Search(null);
                // Today's bounds are made in client time, then converted to UTC to match the
                // stored times.
                var timezone = ClientSettingBase<TimeZoneInfo, ClientSettings.Timezone>.GetValue();
                var client_today = TimeZoneInfo.ConvertTimeFromUtc( DateTime.UtcNow, timezone );
                var today_start = DateTimeHelper.ConvertClientTimeToUTC( client_today.MakeStartDate(), timezone );
                // Example: for a client zone five hours behind UTC, today_start is 05:00 UTC and
                // today_end is 05:00 UTC on the following day.
                var today_end = DateTimeHelper.ConvertClientTimeToUTC( client_today.MakeStartDate().AddDays(1), timezone );
                foreach (var ecs in all_sessions)
                {
                    // Only occurrences that lie wholly within today are kept: they begin at or
                    // after the client's midnight and end by the client's next midnight.
                    var occurs = GetByParentID(ecs.ExtendedCareSessionID, null).Where( x=>x.BeginDateTime >= today_start && x.EndDateTime <= today_end );

                    foreach (var occur in occurs)
                    {
                        // ExtendedCareSessionID is not a stored column; it is filled only here so
                        // callers can tell which session each occurrence came from.
                        occur.ExtendedCareSessionID = ecs.ExtendedCareSessionID;
                    }

                    all_ecs.AddRange(occurs);
                }
                

                return all_ecs;
            }


            /// <summary>
            /// Returns a session's occurrences ordered by begin time, including inactive ones.
            /// SignupsCount counts only signups marked SIGNED_UP, CHECKED_IN or CHECKED_OUT, using
            /// the same rule as CurrentExtendedCareCapacity, computed in SQL.
            /// </summary>
            public static List<Occurrence.Full> GetForExtendedCareSession(Guid ExtendedCareSessionID)
            {

                using (PlatformDataContext ctx = NewDataContext)
                {
                    var q = search_query(ctx, null).Where(o => o.ParentID == ExtendedCareSessionID ).OrderBy( o => o.BeginDateTime ).Select(o => new Full
                    {
                        OccurrenceID = o.OccurrenceID,
                        Title = o.Title,
                        Description = o.Description,
                        Capacity = o.Capacity,
                        Active = o.Active,
                        BeginDateTime = o.BeginDateTime,
                        EndDateTime = o.EndDateTime,
                        SignupsCount = ctx.tw_ExtendedCareSignups.Where(x => x.AttendanceType == "SIGNED_UP" || x.AttendanceType == "CHECKED_IN" || x.AttendanceType == "CHECKED_OUT")
                        .Where(x => x.OccurrenceID == o.OccurrenceID).Count()
                    });

                    return q.ToList();
                }
            }


            /// <summary>
            /// Builds the portal view for one occurrence. The occurrence, signup and participant
            /// ids must all resolve, because each loaded object is dereferenced without a null
            /// check. The session title is looked up through the signup's session.
            /// </summary>
            public static ExtendedCareOccurrencePortalShape GetForPublicExtendedCareOccurrenceView(Guid OccurrenceID, Guid ExtendedCareSignupID, Guid ExtendedCareParticipantID)
            {
                QueryModifier qm = new QueryModifier();
                qm.AddColumnFilter(new ColumnFilter("OccurrenceID", "System.Guid", OccurrenceID.ToString()));

                using (PlatformDataContext ctx = NewDataContext)
                {
                    var all_occurs = search_query_composite(ctx, qm).Select(s => s).Apply(ctx, qm);

                    var es = ExtendedCareSignup.App.Get(ExtendedCareSignupID);

                    var parti = ExtendedCareParticipant.App.GetFull(ExtendedCareParticipantID);


                    var eos = all_occurs.FirstOrDefault();

                    var new_esc = ExtendedCareOccurrencePortalShape.New( eos );



                    new_esc.ExtendedCareSignupID = es.ExtendedCareSignupID;

                    new_esc.Firstname = parti.Firstname;
                    new_esc.Lastname = parti.Lastname;


                    new_esc.ExtendedCareSessionTitle = ExtendedCareSession.App.Get(es.ExtendedCareSessionID).Title;
                    // The date is taken from the stored BeginDateTime as it is, with no client
                    // time zone conversion, and formatted as a short date.
                    new_esc.OccurrenceDateTime = eos.BeginDateTime.ToShortDateString();   

            
                    return new_esc;
                }
            }



        /// <summary>
        /// Confirmed works as three states. Null returns an Info result asking for confirmation and
        /// changes nothing; false returns Success without changes; true loads the occurrence, marks
        /// it inactive and saves, completing the transaction only on success.
        /// </summary>
        public static ValidationResultCollection Deactivate(Guid OccurrenceID, bool? Confirmed)
        {
            using (var ts = TransactionHelper.NewReadCommitted())
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
                if (Confirmed == null)
                {
                    ret += new ValidationResult
                                {
                                   ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Info,
                                   ReturnAnyConfirmationResult = true,
                                   Message = "Are you sure you want to deactivate the selected Ocurrence(s)"
                                };
                }
                else if (Confirmed == false)
                {
                    return ret;
                }
                else
                {
                    var occurrences = App.Get(OccurrenceID);
                    occurrences.Active = false;
                    ret = App.Update(occurrences);
                    if (ret.WasSuccessful)
                        ts.Complete();
                }
                return ret;
            }
        }
        /// <summary>
        /// Unlike Deactivate, this needs no confirmation: it loads the occurrence, sets Active and
        /// saves in one transaction.
        /// </summary>
        public static ValidationResultCollection Activate(Guid OccurrenceID)
        {
            using (var ts = TransactionHelper.NewReadCommitted())
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
                var occurrences = App.Get(OccurrenceID);
                occurrences.Active = true;
                ret = App.Update(occurrences);
                if (ret.WasSuccessful)
                    ts.Complete();
                return ret;
            }
        }

        #endregion
        #region Internal Code

        /// <summary>
        /// An empty or null date string means DateTime.Now in server local time. The comparison
        /// includes occurrences that begin exactly at AfterDate. The session picklist passes
        /// today's midnight as a string.
        /// </summary>
        public static List<Occurrence.Full> GetByParentAfterDate( Guid ParentID, string AfterDateString, QueryModifier modifier = null )
        {
            using ( PlatformDataContext ctx = NewDataContext )
            {

                DateTime AfterDate = System.DateTime.Now;
                if ( !string.IsNullOrEmpty( AfterDateString ) )
                    AfterDate = AfterDateString.ToDateTime();

                var q = search_query( ctx, modifier ).Where( o => o.BeginDateTime >= AfterDate && o.ParentID == ParentID );
                return q.ToList();
            }
        }

        /// <summary>
        /// Returns the number of the occurrence's signups in one of the three counted attendance
        /// states, which is not a remaining capacity. The filtering happens in memory after the
        /// signups are loaded.
        /// </summary>
        public static int CurrentExtendedCareCapacity( Guid OccurrenceID )
        {
            var signups = ExtendedCareSignup.App.GetByOccurrenceID( OccurrenceID, null ).PagedData;

            signups = signups.Where( x => x.AttendanceType == "SIGNED_UP" || x.AttendanceType == "CHECKED_OUT" || x.AttendanceType == "CHECKED_IN" ).ToList();

            return signups.Count;
        }

        #endregion
        }
        #endregion

        public class SystemFilters
        {
        }

        #region Classes
        #region OccurrenceComposite

        /// <summary>
        /// A Full that also carries the two Occurrence objects it was built from. Update(Composite)
        /// saves Target and then Join, while UpdateComposite rebuilds both from the composite's own
        /// values.
        /// </summary>
        [System.Xml.Serialization.XmlType( "OccurrenceComposite", Namespace = "https://schemas.example/schemas/OccurrenceComposite" )]
        public class Composite : Full, IComposite<Occurrence, Occurrence>
        {
            public Composite()
            {

            }

            /// <summary>
            /// The flat properties are filled from both rows by ApplicationCommon.Apply, and each
            /// row is also wrapped as an Occurrence for Target and Join.
            /// </summary>
            public Composite(
                tw_Occurrence obj,
                tw_Occurrence join )
            {
                ApplicationCommon.Apply( this, obj, join );
                this.Target = new Occurrence( obj );
                this.Join = new Occurrence( join );
            }

            public Composite(
                Occurrence obj,
                Occurrence join )
            {
                // This overload keeps the passed objects themselves as Target and Join instead of
                // wrapping copies.
                ApplicationCommon.Apply( this, obj, join );
                this.Target = obj;
                this.Join = join;
            }
 
            #region IComposite Members
            public Occurrence Target { get; set; }
            public Occurrence Join { get; set; }
            #endregion
            #region Constructor stuff
        
            public string RecurrenceRuleTitle { get; set; }
            public string ParentSystemClassTitle { get; set; }
            public string TemplateTitle { get; set; }

            #endregion
        }
        #endregion

        #region Cascading Delete
        /// <summary>
        /// This runs before an occurrence is deleted. It blocks the delete when volunteer signups
        /// exist or attendance with statuses has been taken. Resource joins, session group joins
        /// and extended-care signups are deleted when Confirmed is true, or only counted into a
        /// warning when it is false.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;

                Occurrence o = to_delete as Occurrence;
                // Any object that is not an Occurrence passes through with Success and nothing is
                // checked.
                if (o == null)
                    return ret;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var course_occurrence_message = "";

                    var volunteer_signups = VolunteerSignup.App.GetByOccurrenceID(o.OccurrenceID, null);
                    // Volunteer signups are never deleted here; their presence always adds a
                    // blocking exception result.
                    if (volunteer_signups != null && volunteer_signups.TotalRecords > 0)
                        ret += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Volunteer Signups are using this Occurrences for Occurrence", volunteer_signups.TotalRecords));

                    int rjos_count = 0;
                    var rjds = ResourceJoinOccurrence.App.GetByOccurrenceID(o.OccurrenceID, null);
                    if (rjds != null && rjds.TotalRecords > 0)
                    {
                        rjos_count = rjds.TotalRecords.GetValueOrDefault();
                        // When confirmed, each dependent row is deleted in turn, and the method
                        // returns as soon as ret holds any failure, leaving this transaction
                        // uncompleted.
                        if (Confirmed)
                            foreach (var rjo in rjds)
                            {
                                ret += ResourceJoinOccurrence.App.Delete(rjo.ResourceJoinOccurrenceID, Confirmed: true);

                                if (!ret.WasSuccessful)
                                    return ret;
                            }
                        else
                        {
                            // When not confirmed, only the count is reported. Example: 2 resource
                            // joins add "2 Resource Join Occurrences will also be deleted." to the
                            // message.
                            rjos_count = rjds.TotalRecords.GetValueOrDefault();
                            if (rjos_count > 0)
                                course_occurrence_message += string.Format("<b>{0}</b> Resource Join Occurrences will also be deleted.<br/>", rjos_count);
                        }
                    }

                    int ec_count = 0;
                    var es = ExtendedCareSessionGroupJoinOccurrence.App.GetByOccurrenceID(o.OccurrenceID, null);
                    if (es != null && es.TotalRecords > 0)
                    {
                        // Session group joins follow the same confirmed-delete or count-and-warn
                        // rule as the resource joins above.
                        ec_count = es.TotalRecords.GetValueOrDefault();
                        if (Confirmed)
                            foreach (var e in es)
                            {
                                ret += ExtendedCareSessionGroupJoinOccurrence.App.Delete(e.ExtendedCareSessionGroupJoinOccurrenceID, Confirmed: true);

                                if (!ret.WasSuccessful)
                                    return ret;
                            }
                        else
                        {
                            ec_count = es.TotalRecords.GetValueOrDefault();
                            if (ec_count > 0)
                                course_occurrence_message += string.Format("<b>{0}</b> Extended Care Session Group Join Occurrences will also be deleted.<br/>", ec_count);
                        }
                    }


                    int es_count = 0;
                    var ess = ExtendedCareSignup.App.GetByOccurrenceID(o.OccurrenceID, null);
                    if (ess != null && ess.TotalRecords > 0)
                    {
                        // Extended-care signups follow the same rule, so a confirmed delete
                        // removes the signups themselves.
                        es_count = ess.TotalRecords.GetValueOrDefault();
                        if (Confirmed)
                            foreach (var e in ess)
                            {
                                ret += ExtendedCareSignup.App.Delete(e.ExtendedCareSignupID, Confirmed: true);

                                if (!ret.WasSuccessful)
                                    return ret;
                            }
                        else
                        {
                            es_count = ess.TotalRecords.GetValueOrDefault();
                            if (es_count > 0)
                                course_occurrence_message += string.Format("<b>{0}</b> Extended Care Signups will also be deleted.<br/>", es_count);
                        }
                    }


                    // Only attendance records that carry statuses are counted; any such record
                    // blocks the delete, and the message includes the occurrence's begin time.
                    var attendanceToCheck = Attendance.App.GetAttendanceRecordsWithStatusesForOccurrence(o.OccurrenceID);
                    if (attendanceToCheck != null && attendanceToCheck.TotalRecords > 0)
                        ret += ValidationResult.Exception(string.Format("Cannot delete occurrence for {0} because attendance (<b>{1}</b> students) has already been taken for this day.", o.BeginDateTime, attendanceToCheck.TotalRecords));

                    // The confirmation warning is added only when something would be cascaded and
                    // nothing has blocked the delete, so a blocked delete never asks "Are you
                    // sure".
                    if (!string.IsNullOrEmpty(course_occurrence_message) && ret.WasSuccessful)
                        ret.AddResult(new ValidationResult
                                          {
                                              ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                                              Message = "Are you sure you want to delete this record?<br/><br/>" + course_occurrence_message
                                          });

                    if (ret.WasSuccessful)
                        ts.Complete();
                }
                return ret;
            }
        }
        #endregion
        #region Full

        /// <summary>
        /// Extends Occurrence with lookup titles marked DataField and with unmarked extras that
        /// particular App queries fill in, such as FilledStatus, SignupsCount, HasAttendance,
        /// DateDisplay and ExtendedCareSessionID.
        /// </summary>
        [System.Xml.Serialization.XmlType( "OccurrenceFull", Namespace = "https://schemas.example/schemas/OccurrenceFull" )]
        public class Full : Occurrence, IExtend<Occurrence, Full>
		{
			public Full() { }
            /// <summary>
            /// Copies matching values from any object, such as an Occurrence or a row, through
            /// ApplicationCommon.Apply; FindConflictsForVolunteerSignups uses this to build its
            /// results.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            #region Constructor stuff

            [DataField]
            [NiceName("Recurrence Rule")]
            public string RecurrenceRuleTitle { get; set; }

            [DataField]
            [NiceName( "Type of Parent" )]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Template")]
            public string TemplateTitle { get; set; }

            /// <summary>
            /// The parent's title, which search_query_composite copies into composites.
            /// </summary>
            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            //This is extra!!
            public Guid? StudentID { get; set; }

            public Guid? PersonID { get; set; }
            
            public string DateDisplay { get; set; }

            public string FilledStatus { get; set; }

            public bool Include { get; set; }

            public Guid? ExtendedCareSessionID { get; set; }

            public int SignupsCount { get; set; }

            public string DayOfWeek { get; set; }

            public int DayOfWeekOrder { get; set; }

            public bool HasAttendance { get; set; }

            #endregion
        }

		#endregion

        #region OccurrencePickList
        /// <summary>
        /// Lists every occurrence sorted by Title, but labels each item with its date span from
        /// MakeNiceDisplayTitle and uses the OccurrenceID string as the value.
        /// </summary>
        public class OccurrencePickList : Galsanex.Common.Admin.Views.PickList
        {
			public override List<PickListItem> GetItems( object key )
            {
                List<PickListItem> items = new List<PickListItem>();
				
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting( null, "Title" );

                PagedResult<Occurrence.Full> result = null;

                bool doit = true;

                var pd = key as ParameterDictionary ?? new ParameterDictionary();

                if ( doit )
                    result = Occurrence.App.Search( modifier );

                // An empty search yields a single "None to display" item with a null value instead
                // of an empty list.
                if ( result == null || result.TotalRecords == 0 )
                {
                    return new List<PickListItem>() { new PickListItem( "None to display", null ) };
                }

                foreach( var val in result )
                    items.Add( new PickListItem( Occurrence.App.MakeNiceDisplayTitle( val ), val.OccurrenceID.ToString() ) );

                return items;                
            }

            /// <summary>
            /// Always reports Occurrence; assigned values are discarded.
            /// </summary>
            public override System.Type OperatingOnType
            {
                get
                {
                    return typeof( Occurrence );
                }
                set
                {
                    //gets ignored
                }
            }

            /// <summary>
            /// Finder lookups open the occurrence editor view.
            /// </summary>
            public override System.Type FinderType
            {
                get
                {
                    return typeof( Galsanex.Platform.Application.Views.OccurrenceView );
                }
            }
        }
        #endregion
        #region OccurrencePickListWithExtendedCareSessionIDSearch
        /// <summary>
        /// Lists the active occurrences of one extended-care session, sorted by begin time. The key
        /// must be a ParameterDictionary with ExtendedCareSessionID; without that id the method
        /// returns null rather than an empty list.
        /// </summary>
        public class OccurrencePickListWithExtendedCareSessionIDSearch : Galsanex.Common.Admin.Views.PickList
        {
			public override List<PickListItem> GetItems( object key )
            {
                List<PickListItem> items = new List<PickListItem>();

                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "BeginDateTime");

                var pd = key as ParameterDictionary ?? new ParameterDictionary();

                bool OnlyShowFutureOccurrences = false;

                if (pd != null)
                {
                    // Get Arguments
                    OnlyShowFutureOccurrences = pd.GetValueOr<bool>("OnlyShowFutureOccurrences", false);
                    var ecs_id = pd.GetValueOr<Guid?>("ExtendedCareSessionID", null);
                    if (ecs_id == null)
                        return null;
                    modifier.AddColumnFilter(new ColumnFilter("Active", "System.Boolean", true.ToString()));
                    List<Occurrence.Full> events = new List<Occurrence.Full>();


                    // The future filter starts at today's midnight in server local time, so
                    // occurrences from earlier today are still listed.
                    if (OnlyShowFutureOccurrences)
                        events = Occurrence.App.GetByParentAfterDate(ecs_id.Value, DateTime.Now.Date.ToString(), modifier);
                    else
                        events = Occurrence.App.GetByParentID(ecs_id.Value, modifier).PagedData;


                    foreach (var eo in events)
                    {
                        string iText = eo.Title;

                        // The label reads "title: client date: begin time - end time", with all
                        // parts converted to the client time zone.
                        string oText = eo.BeginDateTime.NormalizeToClientTimezone().ToProperString();
                        oText += ": " + eo.BeginDateTime.NormalizeToClientTimezone().ToLongTimeString()  + " - " + eo.EndDateTime.NormalizeToClientTimezone().ToLongTimeString();

                        items.Add(new PickListItem(iText + ": " + oText, eo.OccurrenceID.ToString()));
                    }
                }
                
                return items;
            }

            public override System.Type OperatingOnType
            {
                get
                {
                    return typeof( Occurrence );
                }
                set
                {
                    //gets ignored
                }
            }


            /// <summary>
            /// A new item opens the occurrence view with the NEW state command, and editing opens
            /// the same view with EDIT.
            /// </summary>
            public override FinderConfiguration FinderNew
            {
                get
                {
                    FinderConfiguration ret = new FinderConfiguration();

                    ret.StateCommand = "NEW";
                    ret.ViewName = typeof( Galsanex.Platform.Application.Views.OccurrenceView );

                    return ret;
                }
            }

            public override FinderConfiguration FinderEdit
            {
                get
                {
                    FinderConfiguration ret = new FinderConfiguration();

                    ret.StateCommand = "EDIT";
                    ret.ViewName = typeof( Galsanex.Platform.Application.Views.OccurrenceView );

                    return ret;
                }
            }
        }
        #endregion
        #endregion

    }
}
